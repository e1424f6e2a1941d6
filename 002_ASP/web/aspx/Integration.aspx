<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_Integration" %>
<%@ Register Src="~/control/header.ascx" TagName="header" TagPrefix="uc" %>
<%@ Register Src="~/control/foot.ascx" TagName="foot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>积分商城 - <%= Application["title"] %></title></head>
<body>
<uc:header ID="Header1" runat="server" />
<div class="crumb"><a href="/aspx/mbindex.aspx">首页</a> &gt; <h1>积分商城</h1></div>
<div class="levels"><h3>会员等级</h3><ul>
<asp:Repeater ID="data1" runat="server"><ItemTemplate><li><%# Eval("name") %>: 经验 <%# Eval("exp") %>, 折扣 <%# Eval("zk") %>, 积分倍数 <%# Eval("score") %></li></ItemTemplate></asp:Repeater>
</ul></div>
<div class="sort"><%= TJ_P5 %> <%= pageToptext %></div>
<ul class="list"><%= isFoundFlase %>
<asp:Repeater ID="cpdata1" runat="server"><ItemTemplate><li class="pd"><a href="<%# STR.goURL("score", Eval("id").ToString()) %>"><img src="<%# STR.FirstLogo(Eval("s_logo").ToString(), "188_150/") %>" /><%# Eval("s_mc") %></a> 积分:<span class="scores"><%# Eval("scores") %></span> 商城价:￥<%# STR.JG(Eval("s_jg").ToString(), 1) %> 已兑<%# Eval("s_buy") %></li></ItemTemplate></asp:Repeater>
</ul>
<div class="pager"><%= pagetext %></div>
<uc:foot ID="Footer1" runat="server" />
</body>
</html>
