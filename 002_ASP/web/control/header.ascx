<%@ Control Language="C#" AutoEventWireup="true" Inherits="control_header" %>
<div class="header">
<div class="logo"><a href="/"><img src="<%= Application["logo"] %>" /></a></div>
<div class="login"><script type="text/javascript" src="/tools/AjaxUser.aspx"></script></div>
<div class="menu"><a href="/aspx/mbindex.aspx">首页</a> | <a href="/aspx/All.aspx">全部分类</a> | <a href="/aspx/Integration.aspx">积分商城</a> | <a href="<%= STR.goURL("news", "1") %>">新闻公告</a> | <a href="/aspx/help.aspx">帮助中心</a> | <a href="/cart/default.aspx">购物车</a> | <a href="/passport/default.aspx">用户中心</a></div>
<div class="search"><form method="get" action="/aspx/catalogsearch.aspx"><input type="text" name="P4" /><input type="submit" value="搜索" /></form>
热门搜索：<%= sosoList %></div>
<div class="minicart">购物车(<span id="PublicCartCount"></span>)<script type="text/javascript" src="/js/jquery.min.js"></script><script type="text/javascript" src="/tool/CartList.aspx"></script></div>
<div class="nav"><%= list %></div>
</div>
