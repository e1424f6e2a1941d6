<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>后台首页</title></head>
<body>
<h3>欢迎使用网站后台管理</h3>
<p>请从左侧菜单选择要管理的内容。</p>
</body>
</html>
