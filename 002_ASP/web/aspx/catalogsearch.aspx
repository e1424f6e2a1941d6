<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_catalogsearch" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>搜索 <%= public_title %> - <%= Application["title"] %></title></head>
<body>
<uc:header ID="header1" runat="server" />
<div class="crumb"><a href="/aspx/mbindex.aspx">首页</a> &gt; 搜索: <span class="green"><%= public_title %></span></div>
<div class="sort"><%= TJ_P5 %> <%= pageToptext %></div>
<ul class="list"><%= isFoundFlase %>
<asp:Repeater ID="cpdata1" runat="server"><ItemTemplate><li class="pd"><a href="<%# STR.goURL("products", Eval("id").ToString()) %>"><img src="<%# STR.FirstLogo(Eval("s_logo").ToString(), "188_150/") %>" /><%# Eval("s_mc") %></a> 市场价:￥<%# STR.JG(Eval("s_jg1").ToString(), 1) %> 商城价:￥<span class="price"><%# STR.JG(Eval("s_jg").ToString(), 1) %></span> 已售<%# Eval("s_buy") %></li></ItemTemplate></asp:Repeater>
</ul>
<div class="pager"><%= pagetext %></div>
<uc:foot ID="foot1" runat="server" />
</body>
</html>
