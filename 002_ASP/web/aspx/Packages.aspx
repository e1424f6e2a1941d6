<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_Packages" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= tcmc %> - <%= Application["title"] %></title><style>.propert input{display:inline!important}</style></head>
<body>
<uc:header ID="Header1" runat="server" />
<div class="crumb"><a href="/aspx/mbindex.aspx">首页</a> &gt; 套餐 &gt; <%= tcmc %></div>
<div class="pics"><img src="<%= pic1 %>" /><ul><%= alpic %></ul></div>
<h1><%= tcmc %></h1>
<form method="post" action="/cart/tbuy.aspx">
<input type="hidden" name="productId" value="<%= tcid %>" />
<%= taocanText %>
<div>原价:￥<span class="yuanjia"><%= yuanjia %></span> 套餐价:￥<span class="xianjia"><%= xianjia %></span> 节省:￥<span class="jieyue"><%= jieyue %></span> 运费: <%= yunfei %></div>
数量: <input type="text" name="qty" value="1" size="3" />
<input type="submit" value="购买套餐" />
</form>
<div class="details"><%= tcdetails %></div>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
