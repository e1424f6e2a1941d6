<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_category" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<%@ Register Src="~/control/hotProduct.ascx" TagName="hotProduct" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= Application["title"] %></title></head>
<body>
<uc:header ID="header1" runat="server" />
<div class="crumb"><a href="/aspx/mbindex.aspx">首页</a> &gt; <%= public_title %></div>
<dl class="filter"><dt>分类:</dt><%= TJ_P1 %></dd></dl>
<dl class="filter"><dt>等级:</dt><%= TJ_P2 %></dd></dl>
<dl class="filter"><dt>重量:</dt><%= TJ_P3 %></dd></dl>
<dl class="filter"><dt>价格:</dt><%= TJ_P4 %></dd></dl>
<div class="sort"><%= TJ_P5 %> <%= pageToptext %></div>
<div class="list">
<asp:Repeater ID="cpdata1" runat="server"><ItemTemplate><div class="pd"><a href="<%# STR.goURL("products", Eval("id").ToString()) %>"><img src="<%# STR.FirstLogo(Eval("s_logo").ToString(), "188_150/") %>" /><%# Eval("s_mc") %></a> 市场价:￥<%# STR.JG(Eval("s_jg1").ToString(), 1) %> 商城价:￥<span class="price"><%# STR.JG(Eval("s_jg").ToString(), 1) %></span> 已售<%# Eval("s_buy") %></div></ItemTemplate></asp:Repeater>
</div>
<div class="pager"><%= pagetext %></div>
<uc:hotProduct ID="hotProduct1" runat="server" />
<uc:foot ID="foot1" runat="server" />
</body>
</html>
