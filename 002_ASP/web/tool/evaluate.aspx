<%@ Page Language="C#" AutoEventWireup="true" Inherits="tool_Evaluate" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>商品评价</title></head>
<body>
<div class="sta">评价数: <span class="count"><%= RecordCounts %></span> 商品评价: <span class="sta1"><%= Sta1 %></span> 服务态度: <span class="sta2"><%= Sta2 %></span> 发货速度: <span class="sta3"><%= Sta3 %></span></div>
<div class="users">评价用户: <%= pUser %></div>
<ul class="pl"><%= isFoundFlase %>
<asp:Repeater ID="cpdata1" runat="server"><ItemTemplate><li><b><%# Eval("username") %></b> <%# Eval("pname") %> <%# Eval("pbz") %> 商品<%# Eval("pa") %> 服务<%# Eval("pb") %> 速度<%# Eval("pc") %> <%# Eval("ptime") %><br /><span class="pvalue"><%# Eval("pvalue") %></span></li></ItemTemplate></asp:Repeater>
</ul>
<div class="pager"><%= pagetext %></div>
</body>
</html>
