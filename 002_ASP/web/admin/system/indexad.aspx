<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_system_indexad" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>首页广告位</title></head>
<body>
<table>
<tr><th>广告位</th><th>图片</th><th>链接 / 商品编号</th><th></th></tr>
<tr><td>A</td><td><img src="<%= alogo %>" height="40" alt="" /></td><td><%= aurl %></td><td><a href="indexada.aspx?lb=a">编辑</a></td></tr>
<tr><td>B</td><td><img src="<%= blogo %>" height="40" alt="" /></td><td><%= burl %></td><td><a href="indexada.aspx?lb=b">编辑</a></td></tr>
<tr><td>C</td><td><img src="<%= clogo %>" height="40" alt="" /></td><td><%= curl %></td><td><a href="indexadb.aspx?lb=c">编辑</a></td></tr>
<tr><td>D</td><td><img src="<%= dlogo %>" height="40" alt="" /></td><td><%= durl %></td><td><a href="indexadb.aspx?lb=d">编辑</a></td></tr>
<tr><td>E</td><td><img src="<%= elogo %>" height="40" alt="" /></td><td><%= eurl %></td><td><a href="indexada.aspx?lb=e">编辑</a></td></tr>
<tr><td>F</td><td><img src="<%= flogo %>" height="40" alt="" /></td><td><%= furl %></td><td><a href="indexada.aspx?lb=f">编辑</a></td></tr>
</table>
</body>
</html>
