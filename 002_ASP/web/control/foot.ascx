<%@ Control Language="C#" AutoEventWireup="true" Inherits="control_footer" %>
<div class="footer">
<%= KEFU %>
<div class="copyright"><a href="/aspx/help.aspx">帮助中心</a> | <a href="/aspx/mbindex.aspx">首页</a><br /><%= Application["copyRight"] %></div>
</div>
