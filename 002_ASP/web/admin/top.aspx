<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_top" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台管理</title></head>
<body>
<b>网站后台管理</b> 您好，<%= USERN %>
| <a href="system/pwdedit.aspx" target="main">修改密码</a>
| <a href="../" target="_blank">网站首页</a>
| <a href="exit.aspx" target="_top">退出</a>
</body>
</html>
