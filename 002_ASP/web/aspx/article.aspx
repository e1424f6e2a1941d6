<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_article" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= p_title %> - <%= Application["title"] %></title><%= keywords %><%= description %></head>
<body>
<uc:header ID="Header1" runat="server" />
<div class="crumb"><a href="/aspx/mbindex.aspx">首页</a> &gt; <%= title %></div>
<h1><%= p_title %></h1>
<div class="info">来源: <%= p_ly %> 时间: <%= p_addtime %> 浏览: <span class="hits"><%= p_hits %></span></div>
<div class="details"><%= p_details %></div>
<ul class="next"><%= p_next %></ul>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
