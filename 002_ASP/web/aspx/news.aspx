<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_news" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= tit %> - <%= Application["title"] %></title></head>
<body>
<uc:header ID="Header1" runat="server" />
<div class="crumb"><a href="/aspx/mbindex.aspx">首页</a> &gt; <h1><%= tit %></h1></div>
<ul class="news">
<asp:Repeater ID="cpdata1" runat="server"><ItemTemplate><li><a href="<%# STR.goURL("article", Eval("id").ToString()) %>"><%# Eval("s_mc") %></a> <span><%# Eval("addtime", "{0:yyyy-MM-dd}") %></span></li></ItemTemplate></asp:Repeater>
</ul>
<div class="pager"><%= pagetext %></div>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
