<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_news_view" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%= p_title %></title></head>
<body>
<h1><%= p_title %></h1>
<p>来源：<%= s_ly %> 时间：<%= addtime %> 点击：<%= hits %></p>
<div><%= p_content %></div>
</body>
</html>
