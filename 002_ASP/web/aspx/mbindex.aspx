<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_mbindex" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<%@ Register Src="~/control/hotProduct.ascx" TagName="hotProduct" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Application["title"] %></title><meta name="keywords" content="<%= Application["keys"] %>" /><meta name="description" content="<%= Application["des"] %>" /></head>
<body>
<uc:header ID="header1" runat="server" />
<div class="banner"><%= bannerbox %></div>
<div class="ad"><%= indexAdA %><%= indexAdB %></div>
<div class="gg"><h3>最新公告</h3><ul><%= newsgg %></ul></div>
<div class="ms"><%= indexAdC %> 秒杀结束: <span id="timeEnd"><%= timeEnd %></span></div>
<div class="ad"><%= indexAdD %><%= indexAdE %></div>
<div class="floor"><h2>1F</h2>
<asp:Repeater ID="data1" runat="server"><ItemTemplate><div class="pd"><a href="<%# STR.goURL("products", Eval("id").ToString()) %>"><img src="<%# STR.FirstLogo(Eval("s_logo").ToString(), "188_150/") %>" /><%# Eval("s_mc") %></a> 市场价:￥<%# STR.JG(Eval("s_jg1").ToString(), 0) %> 商城价:￥<%# STR.JG(Eval("s_jg").ToString(), 0) %></div></ItemTemplate></asp:Repeater>
</div>
<div class="floor"><h2>2F</h2>
<asp:Repeater ID="data2" runat="server"><ItemTemplate><div class="pd"><a href="<%# STR.goURL("products", Eval("id").ToString()) %>"><img src="<%# STR.FirstLogo(Eval("s_logo").ToString(), "188_150/") %>" /><%# Eval("s_mc") %></a> 市场价:￥<%# STR.JG(Eval("s_jg1").ToString(), 0) %> 商城价:￥<%# STR.JG(Eval("s_jg").ToString(), 0) %></div></ItemTemplate></asp:Repeater>
</div>
<div class="floor"><h2>3F</h2>
<asp:Repeater ID="data3" runat="server"><ItemTemplate><div class="pd"><a href="<%# STR.goURL("products", Eval("id").ToString()) %>"><img src="<%# STR.FirstLogo(Eval("s_logo").ToString(), "188_150/") %>" /><%# Eval("s_mc") %></a> 市场价:￥<%# STR.JG(Eval("s_jg1").ToString(), 0) %> 商城价:￥<%# STR.JG(Eval("s_jg").ToString(), 0) %></div></ItemTemplate></asp:Repeater>
</div>
<%= indexAdF %>
<asp:Repeater ID="data4" runat="server"><ItemTemplate><div class="pd_mod"><h2><%# (pubi++) %>. <%# Eval("s_mc") %></h2><div class="pd_mod_navs"><%# clid(Eval("s_lb").ToString(), "8") %></div><%# clids(Eval("s_lb").ToString(), 1, 4) %></div></ItemTemplate></asp:Repeater>
<uc:hotProduct ID="hotProduct1" runat="server" />
<%= PUB_LINK %>
<uc:foot ID="foot1" runat="server" />
</body>
</html>
